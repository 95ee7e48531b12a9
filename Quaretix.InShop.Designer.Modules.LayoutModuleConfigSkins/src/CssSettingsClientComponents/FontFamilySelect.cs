/*
 * Lets the user pick a CSS font-family value from a drop-down of fallback chains of web fonts and
 * reports it to the parent settings window. UpdateGUI must run first: it localizes texts, builds
 * the font catalogue and built-in chains, and fills the combo, whose first item is an empty
 * placeholder. Selection changes save through the parent and rebuild an HTML preview with
 * stylesheet links for fonts that carry a URL. Owner chains merge in through OwnFontFamilies, and
 * add and edit results are recorded there. A nesting event lock silences programmatic changes, and
 * Escape hands focus to the parent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

using Quaretix.InShop.Designer.Interfaces;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Utils;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Modules.SharedUtils.CSS;

namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
	[CssElementIdentifier("font-family")]
	public partial class FontFamilySelect : UserControl, ICssFontFamilySettingsClientComponent
	{
		/// <summary>
		/// Must be assigned before UpdateGUI or any other getText call, because getText
		/// dereferences it without a null check.
		/// </summary>
		private DesignerInfrastructure infrastructure;
		/// <summary>
		/// Receives SaveCssValue, preview and SelectParent calls; SaveData skips a null parent, but
		/// ShowPreview and both Escape handlers dereference it directly.
		/// </summary>
		private ICssSettingsParentWindow parentWindow;
		private string styleName;
		/// <summary>
		/// Read only by SetDefaultValue, which pushes it through the Value setter.
		/// </summary>
		private string defaultValue;
		private string elementName;

        /// <summary>
        /// A counter rather than a flag, so a locked section can call another locking path
        /// (UpdateGUI, the Value setter) without the inner unlock reopening events while the outer
        /// section still runs.
        /// </summary>
        private int eventsLock = 0;
        /// <summary>
        /// Every call must be paired with unlockEvents in a finally block, as the Value setter and
        /// UpdateGUI do; an unpaired lock leaves the control silent, with selection changes no
        /// longer saving or previewing.
        /// </summary>
        private void lockEvents()
        {
            eventsLock++;
        }

        /// <summary>
        /// Decrements only above zero, so a surplus unlock leaves the counter at zero instead of
        /// going negative and needing extra locks before events are suppressed again.
        /// </summary>
        private void unlockEvents()
        {
            if (eventsLock > 0)
                eventsLock--;
        }

        /// <summary>
        /// Checked by the selection handler and ShowPreview; true while any lock is outstanding.
        /// </summary>
        private bool eventsLocked()
        {
            return eventsLock > 0;
        }

        /// <summary>
        /// Built-in chains, recreated by createPredefinedList on each UpdateGUI; null until the
        /// first call.
        /// </summary>
        private ListWebFontFamilyList predefinedFamilies;
        /// <summary>
        /// Merge of the built-in chains and the owner's chains, or null when the owner supplied
        /// none; only setOwnFontFamilies writes it.
        /// </summary>
        private ListWebFontFamilyList allFontFamilies;
        /// <summary>
        /// The chains the combo is filled from and that the add and edit dialogs get as
        /// alternatives; falls back to the built-in chains when no merge exists, so it is null
        /// before the first UpdateGUI as well.
        /// </summary>
        public ListWebFontFamilyList AllFontFamilies
        {
            get
            {
                if (allFontFamilies != null)
                    return allFontFamilies;
                else
                    return predefinedFamilies;
            }
        }

		/// <summary>
		/// Only the empty catalogue dictionary is created here; the fonts, chains and combo items
		/// wait for UpdateGUI, which needs Infrastructure for the localized descriptions.
		/// </summary>
		public FontFamilySelect()
		{
			InitializeComponent();

            // Created once and refilled in place by createPredefinedList, so the reference handed
            // to the add and edit dialogs stays the same object.
            predefinedFonts = new Dictionary<string, WebFontFamily>();
		}

		#region Nacteni dat a pripraveni WebFontFamily objektu		

	    /// <summary>
	    /// Text drawn for the empty first combo item, in the closed box and in the open list;
	    /// loaded in UpdateGUI.
	    /// </summary>
	    private string strFontNotSelected;
        
        /// <summary>
        /// Font catalogue keyed by the lower-cased font name, so lookups through getPredefinedFont
        /// ignore case: "times" and "Times" find the same entry.
        /// </summary>
        private Dictionary<string, WebFontFamily> predefinedFonts;

	    /// <summary>
	    /// Rebuilds the catalogue and the built-in chains from scratch. The dictionary is cleared
	    /// first because Dictionary.Add throws on an existing key, so a second UpdateGUI would
	    /// otherwise fail on the first font. Descriptions go through getText, so the language
	    /// manager decides the shown texts and the literals here are only the fallbacks.
	    /// </summary>
	    private void createPredefinedList()
        {
            predefinedFonts.Clear();
            WebFontFamily woFont = null;

            // The first entries pass a single localized text; from the entry with three arguments
            // onward, a text fetched with a key ending in .short is passed before the one ending
            // in .description.
            woFont = new WebFontFamily("serif", getText("font.serif.description", "Základní patkové písmo"));            
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("sans-serif", getText("font.sans-serif.description", "Základní bezpatkové písmo"));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("monospace", getText("font.monospace.description", "Základní neproporcionální písmo"));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("cursive", getText("font.monospace.description", "Základní kurzíva."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("fantasy", getText("font.fantasy.short", "Generické ozdobné"), getText("font.fantasy.description", "Je to celá skupina fontů s ozdobnými charakteristikami."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);

            woFont = new WebFontFamily("Times New Roman", getText("font.times new roman.short", "Oblíbené patkové"), getText("font.times new roman.description", "Times New Roman bývá základní font prohlížečů. Pokud font nezadáte, použije prohlížeč obvykle toto písmo. Jeho patky napomáhají čitelnosti z papíru. Čitelnost na obrazovce je horší, přesto je Times považováno za nejlepší písmo."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Times New Roman CE", getText("font.times new roman.short", "Oblíbené patkové"), getText("font.times new roman.description", "Times New Roman bývá základní font prohlížečů. Pokud font nezadáte, použije prohlížeč obvykle toto písmo. Jeho patky napomáhají čitelnosti z papíru. Čitelnost na obrazovce je horší, přesto je Times považováno za nejlepší písmo."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Times", getText("font.times.short", "Rodina patkových písem"), getText("font.times.description", "Jedná se o celou rodinu patkových písem, používá se jako náhradní pro případ, kdy konkrétní Times písmo není dostupné."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Times CE", getText("font.times.short", "Rodina patkových písem"), getText("font.times ce.description", "Jedná se o celou rodinu patkových písem, používá se jako náhradní pro případ, kdy konkrétní Times písmo není dostupné."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Times New", getText("font.timesnew.short", "Patkové písmo"), getText("font.times.description", "Varianta Times New Roman. Používá se jako záložní."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Times New CE", getText("font.timesnewce.short", "Patkové písmo"), getText("font.times ce.description", "Varianta Times New Roman. Používá se jako záložní."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Helvetica", getText("font.helvetica.short", "Rodina bezpatkových písem"), getText("font.helvetica.description", "Hojně používaná rodina bezpatkového písma. Obvykle se používá jako záložní pro další typy bezpatkových písem"));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Helvetica CE", getText("font.helvetica.short", "Rodina bezpatkových písem"), getText("font.helvetica ce.description", "Hojně používaná rodina bezpatkového písma s podporou českých znaků. Obvykle se používá jako záložní pro další typy bezpatkových písem"));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Garamond", getText("font.garamond.short", "Patkové písmo"), getText("font.Garamond.description", "Garamond je patkové písmo renesančního řezu. Pozoruhodná je zejména kurzíva. Díky patkám je dobře čitelné. Používá se zejména na nadpisy. Pro běžný text se však příliš nedoporučuje, protože je velmi vzdušné. Často toto písmo nebývá nainstalované, proto se jistí Timesem. Řídce se vyskytují problémy s českými znaky."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Arial", getText("font.arial.short", "Běžné bezpatkové písmo"), getText("font.Arial.description", "Jedná se o jednoduché bezpatkové písmo, je velmi často používáno. Chybějící patky snižují jeho čitelnost z papíru, ale pro obrazovku je velmi vhodné. Jeho atraktivitu snižuje \"okoukanost\" a velká zahuštěnost. Nebývají s ním problémy, protože patří do základních instalací na všech systémech. Přesto se někdy jistí Helveticou a sans-serifem. Chybuje v češtině na Win 3.11 (a tak je lepší deklarovat ho jako \"Arial CE\"). Je třeba dávat pozor na to, že Arial je písmo opticky i fakticky vyšší, protože má vysoké malé znaky. Používáte-li Arial zárověň s Timesem, zmenšete Arial."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Arial CE", getText("font.arial.short", "Běžné bezpatkové písmo"), getText("font.Arial CE.description", "Jedná se o jednoduché bezpatkové písmo s podporou českých znaků, je velmi často používáno. Chybějící patky snižují jeho čitelnost z papíru, ale pro obrazovku je velmi vhodné. Jeho atraktivitu snižuje \"okoukanost\" a velká zahuštěnost. Nebývají s ním problémy, protože patří do základních instalací na všech systémech. Přesto se někdy jistí Helveticou a sans-serifem. Chybuje v češtině na Win 3.11 (a tak je lepší deklarovat ho jako \"Arial CE\"). Je třeba dávat pozor na to, že Arial je písmo opticky i fakticky vyšší, protože má vysoké malé znaky. Používáte-li Arial zárověň s Timesem, zmenšete Arial."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Verdana", getText("font.verdana.short", "Oblíbené bezpatkové písmo"), getText("font.Verdana.description", "Nové písmo vynikající svou kulatostí, nyní velmi oblíbené. Patří do skupin bezpatkových písem, je trochu podobné Arialu. Na rozdíl od něj má širší znaky a o něco vyšší malé znaky. Je velmi špatně čitelné, což je možné kompenzovat nastavením malé velikost a vysokého řádkování. Na mnoha starších systémech se nevyskytuje a občas má problémy s českými znaky. Jistí se Arialem nebo Courierem. "));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Verdana CE", getText("font.verdana.short", "Oblíbené bezpatkové písmo"), getText("font.Verdana CE.description", "Nové písmo vynikající svou kulatostí, nyní velmi oblíbené, s podporou českých znaků. Patří do skupin bezpatkových písem, je trochu podobné Arialu. Na rozdíl od něj má širší znaky a o něco vyšší malé znaky. Je velmi špatně čitelné, což je možné kompenzovat nastavením malé velikost a vysokého řádkování. Na mnoha starších systémech se nevyskytuje. Řeší problémy základní varianty s českými znaky. Jistí se Arialem nebo Courierem."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Lucida Grande CE", getText("font.Lucida grande CE.short", "Bezpatkové písmo"), getText("font.Lucida Grande CE.description", "Patří do skupiny bezpatkových písem Lucida, působí dojmem lehkosti a uměleckého stylu. Má dobrou podporu na systémech Mac OS X a v prohlížeči Safari, proto se používá jako záložní pro fonty vyskytující se na jiných systémech, např. fontu Verdana"));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Lucida", getText("font.lucida.short", "Rodina bezpatkových písem"), getText("font.Lucida.description", "Jedná se o celou skupinu bezpatkových písem. Má dobrou podporu na mnoha systémech, proto se používá jako záloha pro bezpatková písma, např. Verdana."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Tahoma", getText("font.Tahoma.description", "Alternativní bezpatkové písmo"));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Tahoma CE", getText("font.Tahoma.description", "Alternativní bezpatkové písmo s podporou pro české znaky"));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Courier New", getText("font.courier new.short", "Neproporcionální písmo"), getText("font.Courier New.description", "Strojové písmo. Jeho předností je fakt, že má všechny znaky stejně široké (označuje se jako \"monotype\"). Proto se používá pro různé výpisy kódů, ve kterých musí znaky pod sebe zapadat. Občas se dá použít pro poutavé nadpisy. Prohlížeče toto písmo používají pro elementy <code>, <pre> a podobné. Jistí se starší variantou Courier a generickým monotype."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Courier New CE", getText("font.courier new ce.short", "Neproporcionální písmo"), getText("font.Courier New.description", "Strojové písmo. Jeho předností je fakt, že má všechny znaky stejně široké (označuje se jako \"monotype\"). Proto se používá pro různé výpisy kódů, ve kterých musí znaky pod sebe zapadat. Občas se dá použít pro poutavé nadpisy. Prohlížeče toto písmo používají pro elementy <code>, <pre> a podobné. Jistí se starší variantou Courier a generickým monotype."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Courier", getText("font.courier.short", "Neproporcionální písmo"), getText("font.Courier.description", "Starší typ strojového písma."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Courier CE", getText("font.courier ce.short", "Neproporcionální písmo"), getText("font.Courier.description", "Starší typ strojového písma."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Geneva", getText("font.geneva.short", "Starší bezpatkové písmo"), getText("font.Geneva.description", "Jedno z nejstarších bezpatkových písem dodávaných s OS Macintosh, používá se jako záložní."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Geneva CE", getText("font.geneva.short", "Starší bezpatkové písmo"), getText("font.GenevaCE.description", "Jedno z nejstarších bezpatkových písem dodávaných s OS Macintosh, s rozšířenou podporou pro české znaky. Používá se jako záložní."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("MS Sans Serif", getText("font.MSSansSerif.short", "Bezpatkové písmo"), getText("font.MSSansSerif.description", "Systémové písmo. Je na všech PC s OS Windows. Je možné jej jistit sekundárním fontem Geneva. Mívá problémy s českými znaky. Přestože jde o písmo systémové, není moc k vidění. Pohledné jsou obzvláště menší řezy. Kurzívu je lépe nepoužívat."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("MS Sans Serif CE", getText("font.MSSansSerif.short", "Bezpatkové písmo"), getText("font.MSSansSerifCE.description", "Systémové písmo. Je na všech PC s OS Windows. Je možné jej jistit sekundárním fontem Geneva. Mělo by mít vyřešeny problémy s českými znaky. Přestože jde o písmo systémové, není moc k vidění. Pohledné jsou obzvláště menší řezy. Kurzívu je lépe nepoužívat."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Georgia", getText("font.Georgia.description", "Elegantnější patkové písmo"));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Georgia CE", getText("font.GeorgiaCE.description", "Elegantnější patkové písmo, rozšířená podpora českých znaků."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("New York CE", getText("font.New York CE.description", "Klasické patkové písmo, rozšířená podpora českých znaků."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Impact CE", getText("font.ImpactCe.description", "Velmi tučné úzké titulkové písmo."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Impact", getText("font.Impact.description", "Velmi tučné úzké titulkové písmo."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Sand CE", getText("font.SandCe.description", "Rukou psané tiskací písmo."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Techno CE", getText("font.TechnoCe.description", "Technické písmo."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Comic Sans MS", getText("font.ComicSansMS.description", "Bezpatkové, veselé oblé znaky."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Comic Sans MS CE", getText("font.ComicSansMSCE.description", "Bezpatkové, veselé oblé znaky, rozšířená podpora pro české znaky."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            woFont = new WebFontFamily("Trebuchet MS", getText("font.TrebuchetMS.description", "Elegantní bezpatkové písmo."));
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            // The only entry given a further argument, a stylesheet URL; getFontUrls,
            // isUserDefined and getHtmlFontImport all react to a non-empty Url, so choosing a
            // chain with this font adds a link to the preview.
            woFont = new WebFontFamily("Open Sans", getText("font.OpenSans.short", "Moderní bezpatkové písmo z Google Web Fonts"), getText("font.Open Sans.description", "Google web font. Bezpatkové písmo s neutrálním, ale příjemným vzhledem. Optimalizované pro web, tisk a mobilní prohlížeče."), "https://fonts.googleapis.com/css?family=Open+Sans:400,300italic,300,400italic,600,600italic,700,700italic,800,800italic&subset=latin,latin-ext");
            predefinedFonts.Add(woFont.Name.ToLower(), woFont);
            
            // A new list object on each call, so chains handed to the combo or merged into
            // allFontFamilies earlier are not the objects this rebuild creates.
            predefinedFamilies = new ListWebFontFamilyList();

            WebFontFamilyList woFamily = null; ;
            // Each chain names catalogue fonts in fallback order. Matching ignores case, so
            // lower-case entries such as "times", "helvetica" or "lucida" resolve to the same
            // catalogue objects; a name absent from the catalogue is dropped by createFamilyList.
            woFamily = createFamilyList("Times", new string[]{"Times New Roman CE", "Times New CE", "Times CE", "Times New Roman", "times", "serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Garamond", new string[]{"Garamond", "Times New Roman", "serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Arial", new string[]{"Arial CE", "Helvetica CE", "Arial", "helvetica", "sans-serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Verdana", new string[]{"Verdana CE", "Helvetica CE", "Arial", "helvetica", "sans-serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Tahoma", new string[]{"Tahoma CE", "Arial CE", "Helvetica CE", "Tahoma", "Arial", "lucida", "sans-serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Courier New", new string[]{"Courier New CE", "Courier CE", "Courier New", "courier", "monospace"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("MS Sans Serif", new string[]{"MS Sans Serif CE", "MS Sans Serif", "Geneva", "sans-serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Geneva", new string[]{"Geneva CE", "Arial CE", "Geneva", "Arial", "sans-serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Georgia", new string[]{"Georgia CE", "Times New CE", "New York CE", "Times CE", "Georgia", "times", "serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Impact", new string[]{"Impact CE", "Arial CE", "Techno CE", "Helvetica CE", "Impact", "lucida", "sans-serif"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Comic Sans", new string[]{"Comic Sans MS CE", "Arial CE", "Sand CE", "Helvetica CE", "Comic Sans MS", "lucida", "fantasy"});
            predefinedFamilies.Add(woFamily);
            woFamily = createFamilyList("Trebuchet", new string[]{"Trebuchet MS", "Geneva CE", "lucida", "sans-serif"});
            predefinedFamilies.Add(woFamily);
            // Its first font carries a URL, which makes isUserDefined report this built-in chain
            // as editable.
            woFamily = createFamilyList("Open Sans", new string[]{"Open Sans", "Arial CE", "Helvetica CE", "Arial", "helvetica", "sans-serif"});
            predefinedFamilies.Add(woFamily);
        }

	    /// <summary>
	    /// Produces a chain whose Families hold the shared catalogue instances in the given order;
	    /// a null array yields an empty chain that still has its title.
	    /// </summary>
	    private WebFontFamilyList createFamilyList(string title, params string[] fonts)
        {
            WebFontFamilyList woList = new WebFontFamilyList();
            woList.Title = title;

            if (fonts != null)
            {
                foreach (string name in fonts)
                {
                    // A name missing from the catalogue returns null and is skipped, so the chain
                    // becomes shorter instead of gaining a font without a description.
                    WebFontFamily woFont = getPredefinedFont(name);
                    if (woFont != null)
                        woList.Families.Add(woFont);
                    else
                    { }
                }
            }

            return woList;
        }

        private WebFontFamily getPredefinedFont(string name)
        {
            // Both the check and the fetch lower-case the name, matching how createPredefinedList
            // built the keys.
            if (predefinedFonts != null && predefinedFonts.ContainsKey(name.ToLower()))
                return predefinedFonts[name.ToLower()];
            else
                return null;
        }
		#endregion
        
        /// <summary>
        /// Falls back to the empty string, so in UpdateGUI a missing translation blanks the label,
        /// preview text or tool tip instead of keeping the designer text.
        /// </summary>
        private string getText(string key)
        {
            return getText(key, string.Empty);
        }

        /// <summary>
        /// Looks the key up in the "Normal" section with the "CssFontFamilySettingComponent."
        /// prefix, so "font.serif.description" is requested as
        /// "CssFontFamilySettingComponent.font.serif.description"; a null or empty result, or no
        /// language manager, yields defValue.
        /// </summary>
        private string getText(string key, string defValue)
        {
            if (infrastructure.LanguageManager != null)
            {
                string value = infrastructure.LanguageManager.GetString("Normal", "CssFontFamilySettingComponent." + key);
                if (!string.IsNullOrEmpty(value))
                    return value;
            }

            // nenalezena lokalizační hodnota => vrať default
            return defValue;
        }

	    /// <summary>
	    /// Returns this instance as the UserControl for the host to place.
	    /// </summary>
	    public UserControl Control
		{
			get
			{
				return this;
			}
		}

		public DesignerInfrastructure Infrastructure
		{
			get
			{
				return infrastructure;
			}
			set
			{
				infrastructure = value;
			}
		}

		public ICssSettingsParentWindow ParentWindow
		{
			get
			{
				return parentWindow;
			}
			set
			{
				parentWindow = value;
			}
		}

		public string StyleName
		{
			get
			{
				return styleName;
			}
			set
			{
				styleName = value;
			}
		}

		public string DefaultValue
		{
			get
			{
				return defaultValue;
			}
			set
			{
				defaultValue = value;
			}
		}

		public string ElementName
		{
			get
			{
				return elementName;
			}
			set
			{
				elementName = value;
			}
		}

		/// <summary>
		/// Passed to the parent's ShowPreview overload, which gets the first chance to render the
		/// preview for this element.
		/// </summary>
		public CssXmlElement CssXmlElement
		{
			get;
			set;
		}

		/// <summary>
		/// Hands this component to the parent's SaveCssValue; without a parent the call does
		/// nothing.
		/// </summary>
		public void SaveData()
		{
			if (parentWindow != null)
				parentWindow.SaveCssValue(this);
		}

		/// <summary>
		/// Hodnota css selektoru 
		/// </summary>
		public string Value
		{
			// The CSS list comes from the selected chain's Names; the placeholder item and no
			// selection both give an empty string, because neither is a WebFontFamilyList.
			get
			{
			    WebFontFamilyList woList = getSelectedFamilyList();                
                if (woList != null)
                {
                    // Names is what the parent stores and what ShowPreview puts after
                    // "font-family: ".
                    return woList.Names;
                }
                else
			    return string.Empty;
			}
			// Selecting happens under the lock, so the resulting SelectedIndexChanged only
			// refreshes the buttons and info texts and does not echo the value back through
			// SaveData.
			set
			{
				lockEvents();
				try
				{
				    // Resolves an existing combo item or builds a new chain from the string; a
				    // chain not yet listed is appended so it can be selected. A null or blank
				    // value gives null, which clears the selection.
				    WebFontFamilyList woList = findFamilyListByNames(value);
                    if (woList != null && cbFontFamilies.Items.IndexOf(woList) == -1)
                    {
                        cbFontFamilies.Items.Add(woList);
                    }
                    // Setting SelectedItem raises SelectedIndexChanged, which fills the
                    // description and names box even though saving is suppressed.
                    cbFontFamilies.SelectedItem = woList;
				    // Needs predefinedFamilies, so UpdateGUI must have run before Value is set.
				    btnEditFont.Enabled = isUserDefined(woList);
				}
				finally
				{
					unlockEvents();
				}

				// Called after unlocking, so the preview runs only when no outer lock is held;
				// inside UpdateGUI or another locked section it returns at once.
				ShowPreview();
			}
		}

        /// <summary>
        /// Null when the placeholder string is selected or nothing is selected.
        /// </summary>
        private WebFontFamilyList getSelectedFamilyList()
        {
            WebFontFamilyList woList = cbFontFamilies.SelectedItem as WebFontFamilyList;
            return woList;
        }

        /// <summary>
        /// First scans the combo items, so a value matching a listed chain reuses that object with
        /// its title and descriptions; the comparison calls WebFontFamilyList.Equals with the raw
        /// string.
        /// </summary>
        private WebFontFamilyList findFamilyListByNames(string value)
        {
            foreach (object item in cbFontFamilies.Items)
            {
                if (item is WebFontFamilyList)
                {
                    WebFontFamilyList woList = item as WebFontFamilyList;
                    if (woList != null)
                    {
                        if (woList.Equals(value))
                        {
                            return woList;
                        }
                    }
                }
            }

            // Otherwise the string is split on commas as a fallback chain. For "serif, 'Foo',
            // monospace" the pieces are trimmed and unquoted for lookup: serif and monospace are
            // found in the catalogue, while 'Foo' becomes a new WebFontFamily built from the
            // untrimmed piece.
            if (value != null && value.Trim() != string.Empty)
            {
                WebFontFamilyList woList = new WebFontFamilyList();
                string[] names = value.Split(',');
                foreach (string n in names)
                {
                    WebFontFamily woFont = getPredefinedFont(WebFontFamily.removeQuotes(n.Trim()));
                    if (woFont == null)
                    {
                        woFont = new WebFontFamily(n);
                    }
                    woList.Families.Add(woFont);
                }
                // The title becomes the first font's name, "serif" in the example; the chain is
                // not added to the combo here, the Value setter does that.
                if (woList.Families.Count > 0)
                    woList.Title = woList.Families[0].Name;
                return woList;
            }

            return null;
        }

		/// <summary>
		/// Must be called once Infrastructure is set and before Value or OwnFontFamilies are used,
		/// since it creates the catalogue and predefinedFamilies those paths read. Runs under the
		/// lock so any selection events raised while the combo is cleared and refilled neither save
		/// nor preview.
		/// </summary>
		public void UpdateGUI()
		{
            lockEvents();
            try
            {
                strFontNotSelected = getText("FontNotSelected");
                lblSelectFamilies.Text = getText("lblSelectFamilies"); 
                lblPreviewText.Text = getText("lblPreviewText");
                ePreviewText.Text = getText("ePreviewText.CZ");
                toolTip1.SetToolTip(ePreviewText, getText("ePreviewText.ToolTip"));
                toolTip1.SetToolTip(lblSelectFamilies, getText("lblSelectFamilies.ToolTip"));
                toolTip1.SetToolTip(btnAddFont, getText("btnAddFont.ToolTip"));
                // Rebuilding the catalogue replaces the font objects, so descriptions follow the
                // current language after every call.
                createPredefinedList();
                // Clearing the items drops the previous selection; Value has to be set again to
                // show one.
                refillComboFontFamilies();
            }
            finally
            {
                unlockEvents();
            }
        }

	    /// <summary>
	    /// Item 0 is always the empty-string placeholder: DrawItem treats index 0 as "no font", and
	    /// Value reports it as an empty string, so nothing may be inserted before it.
	    /// </summary>
	    private void refillComboFontFamilies()
        {
            cbFontFamilies.BeginUpdate();

            cbFontFamilies.Items.Clear();

            // prazdny font
            cbFontFamilies.Items.Add(string.Empty);

            // Owner chains follow the built-in ones when a merge exists. Chains added only to the
            // combo by the Value setter or btnAddFont_Click are not in this source and disappear
            // on a refill.
            foreach (WebFontFamilyList woList in AllFontFamilies)
            {
                cbFontFamilies.Items.Add(woList);                
            }            

            cbFontFamilies.EndUpdate();
        }

		public void BeforeControlShow()
		{
            
        }

		/// <summary>
		/// Goes through the Value setter, so the default is resolved, appended if unknown, selected
		/// and previewed like any other value.
		/// </summary>
		public void SetDefaultValue()
		{
            Value = defaultValue;
        }

        /// <summary>
        /// Vrátí URL pro zavedení nutných CSS (na základě použitých fontů)
        /// </summary>
        public List<string> FontUrls
        {
            // Recomputed on each read from the current selection.
            get
            {
                return getFontUrls();
            }
        }

        /// <summary>
        /// vrací zvolenou rodinu fontu
        /// </summary>
        public WebFontFamilyList SelectedFontFamily
        {
            // The selected chain object itself, or null for the placeholder or no selection.
            get
            {
                return getSelectedFamilyList();
            }
        }



        
        /// <summary>
        /// Možnost definovat (nově) uživatelské fonty pro komponentu
        /// </summary>
        public ListWebFontFamilyList OwnFontFamilies
        {
            // The list last assigned by the owner; add and edit record their changes into this
            // same object and set its HasChanges flag.
            get
            {
                return ownFontFamilies;
            }
            set
            {
                setOwnFontFamilies(value);
            }
        }

	    private ListWebFontFamilyList ownFontFamilies;
	    /// <summary>
	    /// Stores the reference and rebuilds the merge: built-in chains first, then owner chains
	    /// not already contained, followed by a refill. A null or empty list discards an existing
	    /// merge and refills; with no merge there is nothing to do. The merge copies
	    /// predefinedFamilies as it is now, so UpdateGUI must have run before a non-empty list is
	    /// assigned.
	    /// </summary>
	    private void setOwnFontFamilies(ListWebFontFamilyList list)
        {
            ownFontFamilies = list;

            if (list == null || list.Count == 0)
            {
                if (allFontFamilies == null)
                {
                    return;
                }
                else
                {
                    allFontFamilies = null;
                    refillComboFontFamilies();
                }
            }
            else
            {
                if (allFontFamilies == null)
                    allFontFamilies = new ListWebFontFamilyList();
                else if (allFontFamilies != null)
                {
                    // The existing merged list is cleared and reused rather than replaced.
                    allFontFamilies.Clear();
                }

                // doplnění předdefinovaných fontů
                foreach (WebFontFamilyList woList in predefinedFamilies)
                {
                    allFontFamilies.Add(woList);
                }

                // doplnění uživatelem definovaných fontů
                if (list != null)
                {
                    foreach (WebFontFamilyList woList in list)
                    {
                        // Duplicates are detected with the list's Contains, so an owner chain
                        // already present, built-in or repeated, appears once.
                        if (!allFontFamilies.Contains(woList))
                            allFontFamilies.Add(woList);
                        else
                        { }
                    }
                }

                refillComboFontFamilies();
            }
        }
	    
        /// <summary>
        /// Vrátí URL pro zavedení nutných CSS (na základě zvoleného fontu)
        /// </summary>
        /// <returns></returns>
        private List<string> getFontUrls()
        {
            // Collects the Url of each font in the selected chain in chain order, keeping
            // duplicates; the result is empty when nothing is selected or no font has a URL.
            List<string> woResult = new List<string>();

            WebFontFamilyList woList = getSelectedFamilyList();
            if(woList != null)
            {
                foreach(WebFontFamily woFont in woList.Families)
                {
                    if (!string.IsNullOrEmpty(woFont.Url))
                    {
                        woResult.Add(woFont.Url);
                    }
                }
            }
            
            return woResult;
        }

        /// <summary>
        /// Provede zobrazení náhledu textu s nastaveným fontem
        /// </summary>
        private void ShowPreview()
        {
            // This is also why UpdateGUI itself never produces a preview.
            if (eventsLocked())  // dalsi refresh se priskubava, takze nemusi byt zobrazen
                return;

            // A true result means the parent rendered the preview for CssXmlElement itself, and
            // the local HTML is not built.
            if (parentWindow.ShowPreview(CssXmlElement))
            {
                return;
            }
            

            string previewText = ePreviewText.Text;
            
            // Repeats the preview text in four blocks, plain, italic, bold and bold italic, to
            // show each style of the chosen font; the text is placed into the markup as typed.
            string htmlCode = string.Format("<div>{0}</div><div><em>{0}</em></div><div><strong>{0}</strong></div><div><strong><em>{0}</em></strong></div>", previewText);

            string cssFontImport = string.Empty;
            WebFontFamilyList woList = getSelectedFamilyList();
            if(woList != null)
            {
                // Only a selected chain can need stylesheet links; with the placeholder the import
                // part stays empty.
                cssFontImport = getHtmlFontImport(woList);
            }


            // The declaration is built from Value, so with the placeholder selected it reads
            // "font-family: " with nothing after it.
            string previewCode = HTMLPreviewCodeGenerator.GenerateCode(
                "font-family: " + Value,
                htmlCode,
                cssFontImport);

            // The string overload receives the finished HTML.
            parentWindow.ShowPreview(previewCode);
        }
        
        /// <summary>
        /// vrací css @import
        /// </summary>
        /// <param name="selectedFamilyList"></param>
        /// <returns></returns>
        private static string getCssFontImport(WebFontFamilyList selectedFamilyList)
	    {
            string result = string.Empty;

            string googleParts = string.Empty;
            bool otherParts = false;

            // zpracováni Google parts
            List<string> googleOtherUrlParts = new List<string>();
            foreach (WebFontFamily woFont in selectedFamilyList.Families)
            {
                if (!string.IsNullOrEmpty(woFont.Url))
                {
                    if (woFont.isGoogleFont())
                    {
                        string f = woFont.getGoogleFamilyDef();
                        List<string> others = woFont.getGoogleOtherUrlParts();

                        if (!string.IsNullOrEmpty(googleParts) && !string.IsNullOrEmpty(f))
                            googleParts += "|";

                        googleParts += f;

                        if(others != null && others.Count > 0)
                        {
                            googleOtherUrlParts.AddRange(others);
                        }
                    }
                    else
                    {
                        if(!string.IsNullOrEmpty(woFont.Url))
                            otherParts = true;
                    }
                }
            }

            if (!string.IsNullOrEmpty(googleParts))
            {
                string otherUrlParams = string.Empty;
                if (googleOtherUrlParts != null && googleOtherUrlParts.Count>0)
                {

                    // odstranění duplicit
                    Dictionary<string, bool> wasThere = new Dictionary<string, bool>();
                    foreach (string op in googleOtherUrlParts)
                    {
                        if (!wasThere.ContainsKey(op))
                        {
                            wasThere.Add(op, true);
                            otherUrlParams += "&" + op;
                        }
                    }
                }
                
                result = "@import url(https://fonts.googleapis.com/css?family=" + googleParts + otherUrlParams + ")";
                result += "\r\n";
            }


            // zpracování Other parts
            if (otherParts)
            {
                foreach (WebFontFamily woFont in selectedFamilyList.Families)
                {
                    if (!string.IsNullOrEmpty(woFont.Url))
                    {
                        if (!woFont.isGoogleFont())
                        {
                            string r = "@import url(";

                            bool hasSpaces = woFont.Url.Contains(" ");
                            string url = woFont.Url;
                            if (hasSpaces)
                                url = "\"" + url + "\"";
                            
                            r += url + ")";
                            result += r;
                            result += "\r\n";
                        }
                    }
                }
            }

            return result;
	    }

        /// <summary>
        /// vrací html link import
        /// </summary>
        /// <param name="selectedFamilyList"></param>
        /// <returns></returns>
        private static string getHtmlFontImport(WebFontFamilyList selectedFamilyList)
        {
            // Builds link tags for the chain's fonts that carry a URL: one combined request
            // covering every Google Fonts entry, then one link per other URL, each line ending
            // with CRLF.
            string result = string.Empty;

            string googleParts = string.Empty;
            bool otherParts = false;

            // zpracováni Google parts
            List<string> googleOtherUrlParts = new List<string>();
            foreach (WebFontFamily woFont in selectedFamilyList.Families)
            {
                if (!string.IsNullOrEmpty(woFont.Url))
                {
                    // Google family definitions are joined with "|", added only when something was
                    // collected before and the new part is not empty; definitions "A:400" and "B"
                    // give "A:400|B", and an empty definition adds nothing.
                    if (woFont.isGoogleFont())
                    {
                        string f = woFont.getGoogleFamilyDef();
                        List<string> others = woFont.getGoogleOtherUrlParts();

                        if (!string.IsNullOrEmpty(googleParts) && !string.IsNullOrEmpty(f))
                            googleParts += "|";

                        googleParts += f;

                        // Extra query parts from all Google fonts are gathered here and
                        // de-duplicated below.
                        if (others != null && others.Count > 0)
                        {
                            googleOtherUrlParts.AddRange(others);
                        }
                    }
                    else
                    {
                        // Any other font with a URL only sets a flag; its link is written in the
                        // second pass.
                        if (!string.IsNullOrEmpty(woFont.Url))
                            otherParts = true;
                    }
                }
            }

            if (!string.IsNullOrEmpty(googleParts))
            {
                string otherUrlParams = string.Empty;
                // Keeps the first occurrence of each part in order, each prefixed with "&": parts
                // "subset=latin", "subset=latin", "display=swap" give
                // "&subset=latin&display=swap".
                if (googleOtherUrlParts != null && googleOtherUrlParts.Count > 0)
                {

                    // odstranění duplicit
                    Dictionary<string, bool> wasThere = new Dictionary<string, bool>();
                    foreach (string op in googleOtherUrlParts)
                    {
                        if (!wasThere.ContainsKey(op))
                        {
                            wasThere.Add(op, true);
                            otherUrlParams += "&" + op;
                        }
                    }
                }

                // The single combined link always comes before other links, whatever the order of
                // fonts in the chain.
                result = "<link href=\"https://fonts.googleapis.com/css?family=" + googleParts + otherUrlParams + "\" rel=\"stylesheet\" type=\"text/css\">";
                result += "\r\n";
            }


            // zpracování Other parts
            if (otherParts)
            {
                // Second pass in chain order, one link per non-Google URL.
                foreach (WebFontFamily woFont in selectedFamilyList.Families)
                {
                    if (!string.IsNullOrEmpty(woFont.Url))
                    {
                        if (!woFont.isGoogleFont())
                        {
                            string r = "<link href=\"";

                            bool hasSpaces = woFont.Url.Contains(" ");
                            string url = woFont.Url;
                            if (hasSpaces)
                                url = "\"" + url + "\"";

                            r += url + "\" rel=\"stylesheet\" type=\"text/css\">";
                            result += r;
                            result += "\r\n";
                        }
                    }
                }
            }

            return result;
        }

        
        private void cbPrimaryFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(eventsLocked())
                return;

            SaveData();
            ShowPreview();
        }

        private void cbSecondaryFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(eventsLocked())
                return;
            
            SaveData();
        }

        /// <summary>
        /// Runs for user and programmatic selection alike. The edit button and info texts are
        /// refreshed even under the lock, so they match a value set through the Value setter; only
        /// saving and previewing are skipped while locked.
        /// </summary>
        private void cbFontFamilies_SelectedIndexChanged(object sender, EventArgs e)
        {
            WebFontFamilyList woList = cbFontFamilies.SelectedItem as WebFontFamilyList;

            bool isUserDefined = this.isUserDefined(woList);
            btnEditFont.Enabled = isUserDefined;
            // The add button is enabled on every selection change.
            btnAddFont.Enabled = true;

            showFontFamilyInfo(woList);
            
            if (eventsLocked())
                return;
            
            SaveData();
            ShowPreview();
        }

        /// <summary>
        /// Editable means not one of the built-in chains, or a chain whose first font has a URL,
        /// which also covers the built-in web-font chain. Reads predefinedFamilies, so it needs
        /// UpdateGUI to have run.
        /// </summary>
        private bool isUserDefined(WebFontFamilyList family)
        {
            return !predefinedFamilies.Contains(family) ||
                  (family.Families.Count >0 && !string.IsNullOrEmpty(family.Families[0].Url));
        }

        /// <summary>
        /// A null chain, such as the placeholder, leaves the previous description and names text
        /// unchanged.
        /// </summary>
        private void showFontFamilyInfo(WebFontFamilyList family)
        {
            if (family != null)
            {
                lblDescription.Text = family.Description;
                editFontFamilies.Text = family.Names;
            }
        }        

        /// <summary>
        /// Supplies the title as display text for chain items; the placeholder string is not a
        /// WebFontFamilyList and keeps its own empty text.
        /// </summary>
        private void cbFontFamilies_Format(object sender, ListControlConvertEventArgs e)
        {
            WebFontFamilyList woList = e.ListItem as WebFontFamilyList;
            if (woList != null)
            {
                e.Value = woList.Title;
            }
        }

        /// <summary>
        /// Owner-draws each entry. The closed box shows one line, while the open list draws two
        /// columns: the title, indented, in a 140-pixel left column, and the short description to
        /// its right, drawn in a font named after the title so it shows that typeface.
        /// </summary>
        private void cbFontFamilies_DrawItem(object sender, DrawItemEventArgs e)
        {
            // With bounds at X=0 and width 359, the left column spans 0–140, the indented title
            // box starts at 16 with width 124, and the description box starts at 140 with width
            // 219.
            int firstColumnWidth = 140;
            const int space = 16;

            string noFonts = strFontNotSelected;

            e.DrawBackground();

            ComboBox cbSender = sender as ComboBox;

            string title = string.Empty;
            string description = string.Empty;
            // Index 0 is the placeholder and a negative index means no item, so title and
            // description stay empty for both.
            if (e.Index > 0)
            {
                WebFontFamilyList family = cbSender.Items[e.Index] as WebFontFamilyList;
                if (family != null)
                {
                    title = family.Title;
                    description = family.ShortDescription;
                }
            }

            // ComboBoxEdit marks painting of the closed box's text area rather than a row of the
            // open list.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                using(StringFormat fmt = new StringFormat())
                {
                    fmt.Alignment = StringAlignment.Near;
                    fmt.LineAlignment = StringAlignment.Center;
                    fmt.Trimming = StringTrimming.EllipsisCharacter;
                    fmt.FormatFlags = StringFormatFlags.NoWrap;

                    // The choice uses the combo's SelectedIndex rather than e.Index, so the edit
                    // area shows the placeholder text whenever item 0 is selected.
                    e.Graphics.DrawString(cbSender.SelectedIndex == 0 ? noFonts : title,
                                          cbSender.Font,
                                          ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                                              SystemBrushes.HighlightText : SystemBrushes.ControlText,
                                          e.Bounds,
                                          fmt);
                }
                
            }
            else   // dropped down
            {
                Rectangle rectLeft = new Rectangle(e.Bounds.X, e.Bounds.Y, firstColumnWidth, e.Bounds.Height);
                Rectangle rectRight = new Rectangle(e.Bounds.X + firstColumnWidth, e.Bounds.Y, e.Bounds.Width - firstColumnWidth, e.Bounds.Height);
                Rectangle rectLeftIndented = new Rectangle(e.Bounds.X + space, e.Bounds.Y, firstColumnWidth - space, e.Bounds.Height);

                // The placeholder row is drawn bold, with a reddish gradient behind the left
                // column when it is not highlighted.
                if (e.Index == 0)
                {
                    using (Font fontBold = new Font(cbSender.Font, FontStyle.Bold))
                    {
                        using (StringFormat fmt = new StringFormat())
                        {
                            fmt.Alignment = StringAlignment.Near;
                            fmt.LineAlignment = StringAlignment.Center;
                            fmt.Trimming = StringTrimming.EllipsisCharacter;
                            fmt.FormatFlags = StringFormatFlags.NoWrap;

                            if (!((e.State & DrawItemState.Selected) == DrawItemState.Selected))
                            {
                                using (LinearGradientBrush brush = new LinearGradientBrush(rectLeft, Color.FromArgb(255, 220, 220), SystemColors.ControlLightLight, 0f))
                                {
                                    e.Graphics.FillRectangle(brush, rectLeft);
                                }
                            }

                            e.Graphics.DrawString(noFonts,
                                                  fontBold,
                                                  ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                                                      SystemBrushes.HighlightText : SystemBrushes.ControlText,
                                                  rectLeftIndented,
                                                  fmt);
                        }
                    }
                }
                else
                {
                    bool drawLinearGradientBack = true;

                    {
                        // Creates a font whose family name is the chain title at the control's
                        // size; if no installed font has that name, GDI+ substitutes a default
                        // family and the description is still drawn.
                        using (Font f1 = new Font(title, Font.Size))
                        {
                            using (StringFormat fmt = new StringFormat())
                            {
                                fmt.Alignment = StringAlignment.Near;
                                fmt.LineAlignment = StringAlignment.Center;
                                fmt.Trimming = StringTrimming.EllipsisCharacter;
                                fmt.FormatFlags = StringFormatFlags.NoWrap;

                                // The gradient is painted only on rows that are not selected, so
                                // the system highlight drawn by DrawBackground stays visible on
                                // the selected row.
                                if (!((e.State & DrawItemState.Selected) == DrawItemState.Selected))
                                {
                                    if (drawLinearGradientBack)
                                    {
                                        using (LinearGradientBrush brush = new LinearGradientBrush(rectLeft, ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.ControlLightLight, 0f))
                                        {
                                            e.Graphics.FillRectangle(brush, rectLeft);
                                        }
                                    }
                                }

                                // The title uses the control font so every title stays legible,
                                // while the description uses f1.
                                e.Graphics.DrawString(title,
                                                      cbSender.Font,
                                                      ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                                                          SystemBrushes.HighlightText : SystemBrushes.ControlText,
                                                      rectLeftIndented,
                                                      fmt);

                                if (!string.IsNullOrEmpty(description))
                                    e.Graphics.DrawString(description,
                                                          f1,
                                                          ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ?
                                                              SystemBrushes.HighlightText : SystemBrushes.ControlText,
                                                          rectRight,
                                                          fmt);
                            }
                        }
                    }
                }
            }

            // Drawn last so the focus rectangle lies over the text.
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Metoda pro přidání nového fontu zadaného uživatelem
        /// </summary>
        private void btnAddFont_Click(object sender, EventArgs e)
        {
            // The dialog gets the current chains as alternatives and the catalogue dictionary
            // itself, so it works with the same font objects.
            NewWebfontFamilyForm fm = new NewWebfontFamilyForm(infrastructure);
            fm.AlternativeFamilies = AllFontFamilies;
            fm.AllFontFamilies = predefinedFonts;

            if (fm.ShowDialog() == DialogResult.OK)
            {
				if (fm.WebFontFamily != null)
				{
					WebFontFamilyList woList = fm.WebFontFamily;

                    // The new chain goes into the combo items and, when the owner supplied a list,
                    // into ownFontFamilies; allFontFamilies is not changed, so a later refill
                    // drops it unless OwnFontFamilies is assigned again.
                    cbFontFamilies.Items.Add(woList);
                    
                    addCustomFamily(woList);

					// Selecting it raises SelectedIndexChanged, which saves the new value and
					// refreshes the preview when events are not locked; the edit button is enabled
					// because the chain is custom.
					cbFontFamilies.SelectedItem = woList;
				    showFontFamilyInfo(woList);
                    btnEditFont.Enabled = true;
				}
            }
            
        }

        /// <summary>
        /// Without an owner list nothing is recorded; Contains stops a second copy, and HasChanges
        /// tells the owner its list was modified.
        /// </summary>
        private void addCustomFamily(WebFontFamilyList family)
        {
            if (ownFontFamilies != null)
            {
                if (!ownFontFamilies.Contains(family))
                {
                    ownFontFamilies.Add(family);
                    ownFontFamilies.HasChanges = true; // musi se nacist pres refresh
                }
            }
        }

        /// <summary>
        /// Expands the description to its content height clamped to 26–90 pixels and places the
        /// details panel 4 pixels below it. Content 50 gives 50, 10 gives 26, 200 gives 90; with
        /// the label top at 53 and height 50, the panel top becomes 107.
        /// </summary>
        private void btnShowMore_Click(object sender, EventArgs e)
        {
            int contentHeight = lblDescription.ContentHeight();
            lblDescription.Height = Math.Min(Math.Max(26, contentHeight), 90);
            pnlMore.Top = lblDescription.Top + lblDescription.Height + 4;
            pnlMore.Visible = true;
            // The show and hide buttons share one location, so exactly one of them is shown after
            // either click.
            btnShowMore.Visible = false;
            btnHideMore.Visible = true;
        }

        /// <summary>
        /// Restores the collapsed 26-pixel label and parks the hidden panel below the show button,
        /// at 56 + 23 + 4 = 79 with the designer positions.
        /// </summary>
        private void btnHideMore_Click(object sender, EventArgs e)
        {
            lblDescription.Height = 26;
            pnlMore.Top = btnShowMore.Top + btnShowMore.Height + 4;
            pnlMore.Visible = false;
            btnShowMore.Visible = true;
            btnHideMore.Visible = false;
        }

        /// <summary>
        /// Metoda pro editaci aktuálně zvoleného fontu
        /// </summary>
        private void btnEditFont_Click(object sender, EventArgs e)
        {
            // Edits the selected chain in place; with the placeholder or nothing selected, the
            // method returns before the dialog is shown.
            NewWebfontFamilyForm fm = new NewWebfontFamilyForm(infrastructure);
            fm.AlternativeFamilies = AllFontFamilies;
            fm.AllFontFamilies = predefinedFonts;
            fm.Editing = true;
            WebFontFamilyList woOriginalToEdit = this.getSelectedFamilyList();

            fm.WebFontFamily = woOriginalToEdit;
            if (fm.WebFontFamily == null)
                return;
            

            if (fm.ShowDialog() == DialogResult.OK)
            {
                if (fm.WebFontFamily != null)
                {
                    WebFontFamilyList woNew = fm.WebFontFamily;

                    // UpdateWith writes the dialog's result into the existing object, so the same
                    // instance stays in the combo, in ownFontFamilies and in any merge; only the
                    // names box is refreshed here.
                    woOriginalToEdit.UpdateWith(woNew);


                    editFontFamilies.Text = woOriginalToEdit.Names;

                    if (ownFontFamilies != null)
                    {
                        // The owner's list is matched by the name of the chain's first font, and
                        // only a match sets HasChanges.
                        if (woOriginalToEdit.Families.Count>0 && ownFontFamilies.ContainsName(woOriginalToEdit.Families[0].Name))
                        {
                            ownFontFamilies.HasChanges = true;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// abort pomocí Escape klávesy
        /// </summary>
        private void FontFamilySelect_KeyDown(object sender, KeyEventArgs e)
        {
            // Ignores an Escape already marked handled by an earlier handler.
            if (e.KeyCode == Keys.Escape && !e.Handled)
            {
                parentWindow.SelectParent();
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Abort pomocí Escape klávesy
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // The virtual-key code from WParam is combined with the current modifier state so
            // KeyCode can be compared with Keys.Escape.
            KeyEventArgs e = new KeyEventArgs((Keys)(int)(long)m.WParam | ModifierKeys);
            
            // Only key-down counts, so one press triggers SelectParent once.
            if (e.KeyCode == Keys.Escape && m.Msg == WM_KEYDOWN)
            {
                if (this.ActiveControl != null)
                {
                    bool go = true;
                    if (this.ActiveControl is ComboBox)
                    {
                        ComboBox cb = this.ActiveControl as ComboBox;
                        // With a combo list open, Escape falls through to base processing so the
                        // list closes instead of the panel giving up focus.
                        if (cb.DroppedDown)
                            go = false;
                    }
                    if (go)
                    {
                        e.SuppressKeyPress = true;
                        e.Handled = true;

                        if (e.SuppressKeyPress)
                        {
                            // Drains queued character messages for this window so the Escape
                            // character is not delivered after focus moves.
                            RemovePendingMessages(WM_CHAR, WM_CHAR);
                            RemovePendingMessages(WM_SYSCHAR, WM_SYSCHAR);
                            RemovePendingMessages(WM_IME_CHAR, WM_IME_CHAR);
                        }

                        if (e.Handled)
                        {
                            // Returning true consumes the key, so the focused child never receives
                            // it.
                            parentWindow.SelectParent();
                            return e.Handled;
                        }
                    }
                }
            }
                      
            // All other keys get the normal preview processing.
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Mirrors the native MSG layout field by field; sequential layout keeps that order for
        /// marshalling, with the point split into two ints.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int pt_x;
            public int pt_y;
        }

        [DllImport("user32.dll", EntryPoint = "PeekMessage", CharSet = CharSet.Auto)]
        private static extern bool PeekMessage([In, Out] ref MSG msg, HandleRef hwnd, int msgMin, int msgMax, int remove);
        /// <summary>
        /// Win32 message identifiers, compared with m.Msg and passed as PeekMessage ranges.
        /// </summary>
        private const int WM_KEYDOWN = 0x100;
        private const int VK_ESCAPE = 27;
        private const int WM_KEYUP = 0x101;
        private const int WM_CHAR = 0x102;
        private const int WM_SYSCHAR = 0x106;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;
        private const int WM_IME_CHAR = 0x286;

        /// <summary>
        /// Returns early once disposed, because reading Handle on a disposed control throws
        /// ObjectDisposedException; otherwise calls PeekMessage for the range msgMin..msgMax on
        /// this window's handle until it returns false.
        /// </summary>
        private void RemovePendingMessages(int msgMin, int msgMax)
        {
            if (IsDisposed)
                return;

            MSG msg = new MSG();
            IntPtr hwnd = Handle;

            while (PeekMessage(ref msg, new HandleRef(this, hwnd), msgMin, msgMax, 1) != false)
                ;
        }


        /// <summary>
        /// Switches between the normal and grey icon to show the button's state; Enabled is set by
        /// the Value setter, the selection handler and btnAddFont_Click.
        /// </summary>
        private void btnEditFont_EnabledChanged(object sender, EventArgs e)
        {
            if (btnEditFont.Enabled)
                btnEditFont.Image = Properties.Resources.font_edit_24x24;
            else
                btnEditFont.Image = Properties.Resources.font_edit_gray_24x24;
        }
    }

}
