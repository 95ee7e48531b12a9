/*
 * This part of the layout designer control builds a table of web font families with localized
 * texts, localizes and themes the control, and saves and restores its placement. It also saves
 * pending design changes, loads profiles into cbProfiles and lists every skin with its usage
 * state. The fields profiles, skins, predefinedFonts and eventsLock are shared state. cbProfiles
 * holds profile TextIDs at the same indices as the profiles list, so LoadProfiles must run before
 * ShowSkinsInSelectedProfile, which reads profiles[cbProfiles.SelectedIndex]. Localized strings
 * come from the language manager, and when a key has no translation the text written here is used.
 */
#region Using
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.GUI.Designer;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Controls;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Constants;


#endregion

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        /// <summary>
        /// Each call rebuilds the font table from scratch. Every entry's text goes through getText,
        /// so a translation under a "font.&lt;name&gt;..." key replaces the default written here.
        /// </summary>
        private void fillPredefinedFonts()
        {
            // A new dictionary is assigned rather than cleared, so repeated calls start from an
            // empty table and any earlier reference to the old table is left unchanged.
            predefinedFonts = new Dictionary<string, WebFontFamily>();
            // The two-argument constructor takes the CSS family name and one localized text. The
            // generic CSS families (serif, sans-serif, monospace, cursive, fantasy) come first and
            // use this form, except fantasy.
            WebFontFamily wff = new WebFontFamily("serif", getText("font.serif.description", "Základní patkové písmo"));
            // Keys are the lowercased family name, so lookups must lowercase the name first.
            // Dictionary.Add throws ArgumentException if two entries lowercase to the same key, so
            // any new name must differ from every other name ignoring case.
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("sans-serif", getText("font.sans-serif.description", "Základní bezpatkové písmo"));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("monospace", getText("font.monospace.description", "Základní neproporcionální písmo"));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("cursive", getText("font.monospace.description", "Základní kurzíva."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            // The three-argument form passes two localized texts, looked up under keys ending in
            // ".short" and ".description". Here the fallback for the first is a short label and
            // for the second a longer explanation.
            wff = new WebFontFamily("fantasy", getText("font.fantasy.short","Generické ozdobné"), getText("font.fantasy.description", "Je to celá skupina fontů s ozdobnými charakteristikami."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);


            // Named families follow the generic ones. A family name containing spaces is stored as
            // written, with its spaces, and its key is that name lowercased, for example "times
            // new roman".
            wff = new WebFontFamily("Times New Roman", getText("font.times new roman.short", "Oblíbené patkové"), getText("font.times new roman.description", "Times New Roman bývá základní font prohlížečů. Pokud font nezadáte, použije prohlížeč obvykle toto písmo. Jeho patky napomáhají čitelnosti z papíru. Čitelnost na obrazovce je horší, přesto je Times považováno za nejlepší písmo."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            // The CE variant is a separate entry with its own name and key ("times new roman ce").
            // It uses the same translation keys as its base family, so one translation changes the
            // texts of both.
            wff = new WebFontFamily("Times New Roman CE", getText("font.times new roman.short", "Oblíbené patkové"), getText("font.times new roman.description", "Times New Roman bývá základní font prohlížečů. Pokud font nezadáte, použije prohlížeč obvykle toto písmo. Jeho patky napomáhají čitelnosti z papíru. Čitelnost na obrazovce je horší, přesto je Times považováno za nejlepší písmo."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Times", getText("font.times.short", "Rodina patkových písem"), getText("font.times.description", "Jedná se o celou rodinu patkových písem, používá se jako náhradní pro případ, kdy konkrétní Times písmo není dostupné."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Times CE", getText("font.times.short", "Rodina patkových písem"), getText("font.times ce.description", "Jedná se o celou rodinu patkových písem, používá se jako náhradní pro případ, kdy konkrétní Times písmo není dostupné."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            // The "Times New" pair follows the same pattern as the others: a base name and a CE
            // name, each stored under its own lowercased key.
            wff = new WebFontFamily("Times New", getText("font.timesnew.short", "Patkové písmo"), getText("font.times.description", "Varianta Times New Roman. Používá se jako záložní."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Times New CE", getText("font.timesnewce.short", "Patkové písmo"), getText("font.times ce.description", "Varianta Times New Roman. Používá se jako záložní."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Helvetica", getText("font.helvetica.short", "Rodina bezpatkových písem"), getText("font.helvetica.description", "Hojně používaná rodina bezpatkového písma. Obvykle se používá jako záložní pro další typy bezpatkových písem"));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Helvetica CE", getText("font.helvetica.short", "Rodina bezpatkových písem"), getText("font.helvetica ce.description", "Hojně používaná rodina bezpatkového písma s podporou českých znaků. Obvykle se používá jako záložní pro další typy bezpatkových písem"));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Garamond", getText("font.garamond.short", "Patkové písmo"), getText("font.Garamond.description", "Garamond je patkové písmo renesančního řezu. Pozoruhodná je zejména kurzíva. Díky patkám je dobře čitelné. Používá se zejména na nadpisy. Pro běžný text se však příliš nedoporučuje, protože je velmi vzdušné. Často toto písmo nebývá nainstalované, proto se jistí Timesem. Řídce se vyskytují problémy s českými znaky."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);



            // The long default description is split across two literals joined with +, which the
            // compiler merges into one constant. The escaped quotes become literal quote marks in
            // the text.
            wff = new WebFontFamily("Arial", getText("font.arial.short","Běžné bezpatkové písmo"),getText("font.Arial.description", "Jedná se o jednoduché bezpatkové písmo, je velmi často používáno. Chybějící patky snižují jeho čitelnost z papíru, ale pro obrazovku je velmi vhodné. Jeho atraktivitu snižuje \"okoukanost\" a velká zahuštěnost. Nebývají s ním problémy, protože patří do základních instalací na všech systémech. Přesto se někdy jistí Helveticou a sans-serifem. Chybuje v češtině na Win 3.11 (a tak je lepší deklarovat ho jako \"Arial CE\"). Je třeba dávat pozor na to, že Arial je písmo opticky i fakticky vyšší," +
                " protože má vysoké malé znaky. Používáte-li Arial zárověň s Timesem, zmenšete Arial."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Arial CE", getText("font.arial.short", "Běžné bezpatkové písmo"), getText("font.Arial CE.description", "Jedná se o jednoduché bezpatkové písmo s podporou českých znaků, je velmi často používáno. Chybějící patky snižují jeho čitelnost z papíru, ale pro obrazovku je velmi vhodné. Jeho atraktivitu snižuje \"okoukanost\" a velká zahuštěnost. Nebývají s ním problémy, protože patří do základních instalací na všech systémech. Přesto se někdy jistí Helveticou a sans-serifem. Chybuje v češtině na Win 3.11 (a tak je lepší deklarovat ho jako \"Arial CE\"). Je třeba dávat pozor na to, že Arial je písmo opticky i fakticky vyšší," +
                " protože má vysoké malé znaky. Používáte-li Arial zárověň s Timesem, zmenšete Arial."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Verdana", getText("font.verdana.short","Oblíbené bezpatkové písmo"),getText("font.Verdana.description", "Nové písmo vynikající svou kulatostí, nyní velmi oblíbené. Patří do skupin bezpatkových písem, je trochu podobné Arialu." +
                " Na rozdíl od něj má širší znaky a o něco vyšší malé znaky. Je velmi špatně čitelné, což je možné kompenzovat nastavením malé velikost a vysokého řádkování. Na mnoha starších systémech se nevyskytuje a občas má problémy s českými znaky. Jistí se Arialem nebo Courierem. "));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Verdana CE", getText("font.verdana.short", "Oblíbené bezpatkové písmo"), getText("font.Verdana CE.description", "Nové písmo vynikající svou kulatostí, nyní velmi oblíbené," +
                " s podporou českých znaků. Patří do skupin bezpatkových písem, je trochu podobné Arialu. Na rozdíl od něj má širší znaky a o něco vyšší malé znaky. Je velmi špatně čitelné, což je možné kompenzovat nastavením malé velikost a vysokého řádkování. Na mnoha starších systémech se nevyskytuje. Řeší problémy základní varianty s českými znaky. Jistí se Arialem nebo Courierem."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            // The lookup keys use mixed case (for example "font.Lucida Grande CE.description"),
            // and getText passes them on to the language manager exactly as written here.
            wff = new WebFontFamily("Lucida Grande CE", getText("font.Lucida grande CE.short","Bezpatkové písmo"),getText("font.Lucida Grande CE.description", "Patří do skupiny bezpatkových písem Lucida, působí dojmem lehkosti a uměleckého stylu. Má dobrou podporu na systémech Mac OS X a v prohlížeči Safari, proto se používá jako záložní pro fonty vyskytující se na jiných systémech, např. fontu Verdana"));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Lucida", getText("font.lucida.short", "Rodina bezpatkových písem"), getText("font.Lucida.description", "Jedná se o celou skupinu bezpatkových písem. Má dobrou podporu na mnoha systémech, proto se používá jako záloha pro bezpatková písma, např. Verdana."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            // The later families (this one and those after it) use the two-argument form with a
            // single description text.
            wff = new WebFontFamily("Tahoma", getText("font.Tahoma.description", "Alternativní bezpatkové písmo"));
            predefinedFonts.Add(wff.Name.ToLower(), wff);
            wff = new WebFontFamily("Tahoma CE", getText("font.Tahoma.description", "Alternativní bezpatkové písmo s podporou pro české znaky"));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Courier New", getText("font.courier new.short", "Neproporcionální písmo"), getText("font.Courier New.description", "Strojové písmo. Jeho předností je fakt, že má všechny znaky stejně široké (označuje se jako \"monotype\"). Proto se používá pro různé výpisy kódů, ve kterých musí znaky pod sebe zapadat. Občas se dá použít pro poutavé nadpisy. Prohlížeče toto písmo používají pro elementy <code>, <pre> a podobné. Jistí se starší variantou Courier a generickým monotype."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Courier New CE", getText("font.courier new ce.short", "Neproporcionální písmo"), getText("font.Courier New.description", "Strojové písmo. Jeho předností je fakt, že má všechny znaky stejně široké (označuje se jako \"monotype\"). Proto se používá pro různé výpisy kódů, ve kterých musí znaky pod sebe zapadat. Občas se dá použít pro poutavé nadpisy. Prohlížeče toto písmo používají pro elementy <code>, <pre> a podobné. Jistí se starší variantou Courier a generickým monotype."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Courier", getText("font.courier.short", "Neproporcionální písmo"), getText("font.Courier.description", "Starší typ strojového písma."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Courier CE", getText("font.courier ce.short", "Neproporcionální písmo"), getText("font.Courier.description", "Starší typ strojového písma."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Geneva", getText("font.geneva.short","Starší bezpatkové písmo"), getText("font.Geneva.description", "Jedno z nejstarších bezpatkových písem dodávaných s OS Macintosh, používá se jako záložní."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Geneva CE", getText("font.geneva.short", "Starší bezpatkové písmo"), getText("font.GenevaCE.description", "Jedno z nejstarších bezpatkových písem dodávaných s OS Macintosh, s rozšířenou podporou pro české znaky. Používá se jako záložní."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("MS Sans Serif", getText("font.MSSansSerif.short","Bezpatkové písmo"),getText("font.MSSansSerif.description", "Systémové písmo. Je na všech PC s OS Windows. Je možné jej jistit sekundárním fontem Geneva. Mívá problémy s českými znaky. Přestože jde o písmo systémové, není moc k vidění. Pohledné jsou obzvláště menší řezy. Kurzívu je lépe nepoužívat."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("MS Sans Serif CE", getText("font.MSSansSerif.short", "Bezpatkové písmo"), getText("font.MSSansSerifCE.description", "Systémové písmo. Je na všech PC s OS Windows. Je možné jej jistit sekundárním fontem Geneva. Mělo by mít vyřešeny problémy s českými znaky. Přestože jde o písmo systémové, není moc k vidění. Pohledné jsou obzvláště menší řezy. Kurzívu je lépe nepoužívat."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Georgia", getText("font.Georgia.description", "Elegantnější patkové písmo"));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Georgia CE", getText("font.GeorgiaCE.description", "Elegantnější patkové písmo, rozšířená podpora českých znaků."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("New York CE", getText("font.New York CE.description", "Klasické patkové písmo, rozšířená podpora českých znaků."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Impact CE", getText("font.ImpactCe.description", "Velmi tučné úzké titulkové písmo."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Impact", getText("font.Impact.description", "Velmi tučné úzké titulkové písmo."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Sand CE", getText("font.SandCe.description", "Rukou psané tiskací písmo."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Techno CE", getText("font.TechnoCe.description", "Technické písmo."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Comic Sans MS", getText("font.ComicSansMS.description", "Bezpatkové, veselé oblé znaky."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Comic Sans MS CE", getText("font.ComicSansMSCE.description", "Bezpatkové, veselé oblé znaky, rozšířená podpora pro české znaky."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            wff = new WebFontFamily("Trebuchet MS", getText("font.TrebuchetMS.description", "Elegantní bezpatkové písmo."));
            predefinedFonts.Add(wff.Name.ToLower(), wff);

            // The four-argument form adds a stylesheet address as the last argument. It is the
            // only entry here that supplies one.
            wff = new WebFontFamily("Open Sans", getText("font.OpenSans.short", "Moderní bezpatkové písmo z Google Web Fonts"), getText("font.Open Sans.description", "Google web font. Bezpatkové písmo s neutrálním, ale příjemným vzhledem. Optimalizované pro web, tisk a mobilní prohlížeče."), "https://fonts.googleapis.com/css?family=Open+Sans:400,300italic,300,400italic,600,600italic,700,700italic,800,800italic&subset=latin,latin-ext");
            predefinedFonts.Add(wff.Name.ToLower(), wff);


        }

        #region Working methods

        /// <summary>
        /// Loads last settings.
        /// </summary>
        public void LoadSettings()
        {

            // Restores the properties listed in PropertiesToLoad for this control. They are keyed
            // by the module instance's unique ID, the same key SaveUserSettings writes under, so
            // each module instance keeps its own settings.
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString(), PropertiesToLoad);
        }
        
        /// <summary>
        /// Saves data that was changed or asks for it
        /// </summary>
        /// <param name="ask">Information of asking for data, whether changed</param>
        /// <returns>True if operation was succesfull</returns>
        public bool SaveSettings(bool ask)
        {
            // Placement is saved on every call, before the change check, so it persists even when
            // the user declines to save or nothing changed.
            SaveUserSettings();
            // The enabled state of btnSave acts as the "unsaved changes" flag. When it is
            // disabled, no dialog is shown and no data is written.
            if (this.btnSave.Enabled)
            {
                bool saveChanges = true;
                // With ask set, a Yes/No dialog decides; any result other than Yes skips saving.
                // The title joins the parent form's caption and a localized title with " - ", so
                // ParentForm must be non-null when ask is true. With ask false, the changes are
                // saved without a prompt.
                if (ask) saveChanges = (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(this.ParentForm.Text + " - " + InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_UserMessageBoxTitle), getText("QuerySaveChanges"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                if (saveChanges)
                {
                    // After SaveData, disabling btnSave clears the change flag, so a second
                    // SaveSettings call neither prompts nor saves again until something re-enables
                    // the button.
                    SaveData();
                    this.btnSave.Enabled = false;
                }
            }
            // The result is true on every path, including when the user answers No, so a caller
            // cannot use it to tell whether data was written.
            return true;

        }

        /// <summary>
        /// Saves the last settings.
        /// </summary>
        private void SaveUserSettings()
        {

            // Writes under the same module unique ID key that LoadSettings reads, so the two calls
            // pair up per module instance.
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString());
        }

        /// <summary>
        /// Updates all controls to meet actual version of language.
        /// </summary>
        private void UpdateGUI()
        {
            // The counter is raised for the whole body and lowered in finally, so it returns to
            // its previous value even if a localization step throws. While the body runs, code
            // that reads eventsLock sees a nonzero value.
            eventsLock++;
            try
            {
                this.toolStrip3.Visible = true;

                // The bulk localization of this control's children runs first. The explicit
                // assignments after it set the texts this call does not cover, or replace the
                // texts it set.
                InstanceInfo.Infrastructure.LanguageManager.LocalizeControl("normal", this, "LayoutModuleConfigSkins.ModuleControl");

                this.ulLayout.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_LayoutDesigner);
                this.avThickPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_Design);

                this.tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_Structure);
                this.tpSlimStructure.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_SlimStructure);
                this.tpSlimSkins.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_SlimSkins);
                // One chained assignment gives the button the same string for its text and its
                // tooltip.
                this.tsbSetDefaultSkin.Text = this.tsbSetDefaultSkin.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_SetDefaultSkin);
                this.tpScheme.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_ColorScheme);
                this.tpTemplatesSet.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_SetOfTemplates);
                this.tpSlimSkins.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_SlimSkins);
                this.tpColors.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_Colors);
                this.tpImages.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_Images);
                this.btnChangeImage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.ChangeImage);
                this.btnRemoveImage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.RemoveImage);
                this.lblImageWidth.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.ImageWidth);
                this.lblImageHeight.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.ImageHeight);
                this.btnSetDefaultSize.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.Default);
                this.btnSetDefaultSize.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.SetDefaultSize);
                this.tsShowPictsLabel.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_ShowImages);

                // This stores a localized format string in a field instead of showing it, so size
                // texts formatted later follow the current language.
                this.strSizeFormat = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.Dimensions);
                this.leImageName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.ImageName);
                this.leImageType.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.ImageType);
                this.leImageSize.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.ImageFileSize);
                this.leImagePath.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.ImagePath);

                this.tpCssSettingsTitle.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_CssSettingsTitle);
                this.tpTemplateStruct.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_TemplateStructTitle);
                this.tpElementSettings.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_ElementStylesTitle);
                this.lbImages.ItemHeight = 115;
                this.tpPreview.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_PreviewTitle);
                this.btnSetDefaultCss.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_SetAsDefaultCssButtonText);
                this.lblImageWarning.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.CuttingWarning);
                this.btnSave.Text = this.btnSave.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.SaveDesign);

                this.tpSkinUsageCondition.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_SkinUsageCondition);


                this.btnExportCss.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_Export);
                this.btnExportCss.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_Export_Tt);
                this.btnImportCss.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_Import);
                this.btnImportCss.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_Import_Tt);

                this.btnProfLanguages.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.EshopDesigner_TranslatesOfLabelsInModules);

                this.leDefaultPriceList.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_DefaultPriceList);
                this.leDefaultCategory.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_DefaultCategory);
                this.btnMerchantImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_MerchantImages);
                this.btnMarksImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_MarkImages);
                this.btnNavigateImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_NavigateImages);
                this.btnOtherImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.LAY_OtherImages);
                this.btnAllImgs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageConsts.AllImages);
                // The image group selection is set to the merchant images button each time the GUI
                // is localized.
                SelectImageGroup(btnMerchantImgs);

                this.tsSelCssLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_Export_Title);
                // These two Add calls append the "all" and "basic" entries to the toolbar combo.
                this.tsSelCssCombo.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_Export_All));
                this.tsSelCssCombo.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_Export_Basic));

                //export-import
                this.tsSelCssLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_ExportImport_Title);
                // Selecting index 0 picks the first combo entry. The width is fitted afterwards so
                // it can account for the item texts just added.
                this.tsSelCssCombo.SelectedIndex = 0;
                AVLabeledEdit.SetWidthOfComboBox(this.tsSelCssCombo);

                // These replace existing items by index instead of adding new ones, so cbSelCss
                // must already hold at least two items. Otherwise the indexer throws
                // ArgumentOutOfRangeException. Index 1 (the "basic" entry) is then selected.
                this.cbSelCss.Items[0] = getText("cbSelCss.Items:all");
                this.cbSelCss.Items[1] = getText("cbSelCss.Items:basic");
                this.cbSelCss.SelectedIndex = 1;
                this.toolTip1.SetToolTip(this.cbSelCss, getText("cbSelCss.ToolTip"));
       
                this.toolTip1.SetToolTip(this.tsCloneSchema, InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_CloneSchemaButton));
                this.tsCloneSkin.AutoToolTip = true;
                this.tsCloneSkin.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_CloneSkinButton);
                this.avLayout.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_Layout);
                this.avSchemaPanel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_Schema);
                this.toolTip1.SetToolTip(this.tsDeleteSchema, InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_DeleteSchemaButton));
                this.tsDeleteSkin.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_DeleteSkinButton);
                tsDeleteSkin.AutoToolTip = true;
                this.toolTip1.SetToolTip(btnPosLayout, InstanceInfo.Infrastructure.LanguageManager.GetString(Constants.LanguageConsts.EshopDesigner_LayoutModuleConfigSkins_SetColorAsDefaultForSkin));
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigSkins.InfoText");

                // Theming runs before the back colour is copied, so btnPosLayout takes panel16's
                // colour as it stands after ThemeForm.
                ThemeColorManager.ThemeForm(this);
                btnPosLayout.BackColor = panel16.BackColor;

                this.toolStrip1.Visible = true;
                this.toolStrip2.Visible = true;
                this.toolStrip3.Visible = true;

                // In read-only mode the actions that change data are hidden (save, set default
                // skin, clone schema, clone skin, delete skin), and the skin usage condition and
                // template tabs are disabled. Nothing here makes them visible or enabled again
                // when ReadOnly is false.
                if (ReadOnly)
                {
                    this.btnSave.Visible = false;        //ulozit zmeny
                    this.tsbSetDefaultSkin.Visible = false;   //set default skin
                    //for schema
                    this.tsCloneSchema.Visible = false;       //klonovat schema
                    //for Skin
                    this.tsCloneSkin.Visible = false;      //klonovat skin
                    this.tsDeleteSkin.Visible = false;    //smazat skin
                    this.tpSkinUsageCondition.Enabled = false;    //skin usage condition
                    //Template tab disable
                    this.tabPage1.Enabled = false;

                }

            }
            finally
            {
                // Undoes the increment at the start of UpdateGUI, keeping eventsLock balanced.
                eventsLock--;
            }
        }

        /// <summary>
        /// Same as the two-argument overload with an empty default, so an untranslated key yields
        /// string.Empty.
        /// </summary>
        private string getText(string key)
        {
            return getText(key, string.Empty);
        }

        /// <summary>
        /// Looks up the key in the "Normal" group with the prefix
        /// "LayoutModuleConfigSkins.ModuleControl.". For example, "QuerySaveChanges" is looked up
        /// as "LayoutModuleConfigSkins.ModuleControl.QuerySaveChanges".
        /// </summary>
        private string getText(string key, string defValue)
        {
            string retVal = string.Empty;

            // When no language manager is set, retVal stays empty and the default is returned, so
            // font texts still get their built-in defaults.
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                retVal = InstanceInfo.Infrastructure.LanguageManager.GetString("Normal", "LayoutModuleConfigSkins.ModuleControl." + key);
            }

            // A null or empty translation both fall back to defValue, so an empty translation can
            // never replace the default text.
            if (string.IsNullOrEmpty(retVal)) return defValue;
            return retVal;
        }

        private void LoadProfiles()
        {
            // The profiles field is replaced before the combo is refilled. Each combo item is the
            // TextID of the profile at the same index, and other code relies on that matching
            // order when it indexes profiles by cbProfiles.SelectedIndex.
            profiles = layoutModule.GetProfiles();
            // BeginUpdate/EndUpdate stop the combo from repainting once per item, and the finally
            // block ends the update even if filling throws.
            cbProfiles.BeginUpdate();
            try
            {
                cbProfiles.Items.Clear();
                for (int i = 0; i <= profiles.Count - 1; i++) cbProfiles.Items.Add(profiles[i].ISObject.TextID);
                // The first profile is selected only when there is one. With an empty list
                // SelectedIndex stays -1, and ShowSkinsInSelectedProfile would then fail when it
                // indexes profiles with it.
                if (profiles.Count > 0) cbProfiles.SelectedIndex = 0;
            }
            finally { cbProfiles.EndUpdate(); }
        }

        public void ShowSkinsInSelectedProfile()
        {
            // The previous selection is captured before Items.Clear resets it, so it can be
            // restored after the list is refilled.
            int lastIndex = lbSkins.SelectedIndex;
            int firstIndex = 0;
            // Every skin from layoutModule is listed, not just those tied to the selected profile.
            // The profile only decides each skin's usage state through SetSkinTag.
            skins = layoutModule.GetAllSkins();
            lbSkins.BeginUpdate();
            try
            {
                lbSkins.Items.Clear();
                bool found = false;
                for (int i = 0; i <= skins.Count - 1; i++)
                {
                    lbSkins.Items.Add(skins[i]);
                    Skin skin = (Skin)skins[i];
                    // The selected profile is made the business core's active profile on each
                    // pass. Its skin usage conditions are read through that active profile, so
                    // cbProfiles must have a selection here.
                    InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = (ISObjectBase)profiles[cbProfiles.SelectedIndex];
                    SkinUsageConditionCollection skinUsageConditions = (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile).AllSkinUsageConditions;
                    // When SetSkinTag returns true for a skin, firstIndex records its position.
                    // Later matches overwrite earlier ones, so with matches at positions 1 and 4,
                    // firstIndex ends as 4.
                    if (SetSkinTag(skin, skinUsageConditions))
                    {
                        found = true;
                        firstIndex = i;
                    }
                }
                // If no skin matched, the first listed skin gets a new default usage condition for
                // the active profile. With no skins the loop never ran and SetFirstSkinAsDefault
                // returns at once.
                if (!found)
                {
                    //neexistuje ani jeden skin, ktery ma pouziti pro aktualni jazyk
                    SetFirstSkinAsDefault();
                }
                // Without a previous selection, the last matching skin (or position 0 if none
                // matched) is selected when the list is not empty.
                if (lastIndex < 0)
                {
                    if (lbSkins.Items.Count > 0) lbSkins.SelectedIndex = firstIndex;
                }
                else
                {
                    // A previous selection is restored only if that position still exists. For
                    // example, index 3 with only 2 skins now listed leaves the list with no
                    // selection after the clear.
                    if (lbSkins.Items.Count - 1 >= lastIndex) lbSkins.SelectedIndex = lastIndex;
                }
                // The button state is refreshed inside the update block, after the selection has
                // been settled.
                UpdateSetDefaultUsageCondidionButton();
            }
            finally { lbSkins.EndUpdate(); }
        }

        private void SetFirstSkinAsDefault()
        {
            // Reads lbSkins.Items[0], so nothing is done when the list holds no skin.
            if (lbSkins.Items.Count == 0) return;
            // The condition is created for whatever is currently the active profile.
            // ShowSkinsInSelectedProfile sets that profile in its loop before this runs. If the
            // active profile is not a Profile, the as cast leaves Profile null.
            SkinUsageCondition sucNew = new SkinUsageCondition(InstanceInfo.Infrastructure.BusinessCore);
            sucNew.Profile = InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile;
            // The condition is linked both ways: it references the first listed skin, and it is
            // added to that skin's own condition collection. Only that skin is then saved.
            sucNew.Skin = lbSkins.Items[0] as Skin;
            sucNew.IsDefault = true;
            (lbSkins.Items[0] as Skin).AllSkinUsageConditions.Add(sucNew);
            (lbSkins.Items[0] as Skin).Save();
        }

        /// <summary>
        /// A read-only view; the selection logic lives in getSelectedSkin.
        /// </summary>
        public Skin SelectedSkin
        {
            get { return getSelectedSkin(); }
        }

        /// <summary>
        /// Read-only access to the schema currently chosen in cbSchemata.
        /// </summary>
        public Schema ActualSchema
        {
            get { return getActualSchema(); }
        }

        private Schema getActualSchema()
        {
            // Returns null when nothing is selected. The direct cast throws InvalidCastException
            // if the selected item is not a Schema.
            return (Schema)cbSchemata.SelectedItem;
        }

        #endregion //Working methods
    }
}
