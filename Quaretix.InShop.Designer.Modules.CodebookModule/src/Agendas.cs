/*
 * Builds, once when the class is first used, the fixed list of codebook agendas that the module
 * shows, and maps a tree item ID back to one of them. Each agenda is either handed to a dedicated
 * codebook class or described generically by a collection loader, a new-item factory and a list of
 * fields. Some of those fields get option lists from other collections, read each time their
 * lambda is invoked rather than when the list is built. The order of All matters: Find takes the
 * first matching entry and falls back to the first one.
 */
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.GDPR;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.CodebookModule
{
	/// <summary>
	/// Agendy modulu ciselniku s polozkami stromu, na ktere odkazuje obsahovy panel (088 InstanceInfo: jazyky 2001,
	/// zeme 2002, meny 2003, sazby DPH 2007, ceniky 500000100, zpusoby platby 600000100, dopravy 600000200, druhy
	/// duvodu zpracovani 888000200); vyrobci, dodavatele a vlastnosti zbozi maji cisla 2004-2006. Stoji v nastaveni
	/// (2000), ceniky v globalnim nastaveni (10002), platby a dopravy v nastaveni objednavek (600000300), druhy duvodu
	/// zpracovani ve skupine GDPR (888000000, kde ma sve nastaveni i modul nastaveni).
	/// </summary>
	internal static class Agendas
	{
		/// <summary>
		/// Tree item IDs of the groups that hold agendas; when Find is given one of these, no
		/// agenda has it as TreeItemId, so it returns the group's first agenda.
		/// </summary>
		public const int SettingsTreeItemId = 2000;
		public const int GlobalSettingsTreeItemId = 10002;
		public const int OrderSettingsTreeItemId = 600000300;
		public const int GDPRTreeItemId = 888000000;

		/// <summary>
		/// Filled by create in the static initializer, so the list exists before any member is
		/// used; Find depends on its insertion order.
		/// </summary>
		public static readonly List<Agenda> All = create();

		/// <summary>
		/// Agenda polozky stromu; u skupiny jeji prvni agenda, jinak prvni agenda modulu.
		/// </summary>
		public static Agenda Find(int treeItemId)
		{
			// Remembers only the first agenda that belongs to the requested group, but the loop
			// keeps scanning because an agenda with that exact TreeItemId wins. Example:
			// Find(600000300) matches no TreeItemId and returns Payments, the first agenda with
			// that parent; Find(2002) returns Countries.
			Agenda inGroup = null;
			foreach (Agenda agenda in All)
			{
				if (agenda.TreeItemId == treeItemId)
					return agenda;
				if (inGroup == null && agenda.ParentItemId == treeItemId)
					inGroup = agenda;
			}
			// An ID that is neither an agenda nor a group, such as 12345, falls back to All[0],
			// the languages agenda.
			return inGroup ?? All[0];
		}

		private static List<Agenda> create()
		{
			List<Agenda> agendas = new List<Agenda>();
			// Languages and currencies go to dedicated codebook classes, so they get no
			// Collection, NewItem or fields here.
			Agenda agenda = new Agenda("Languages", 2001, SettingsTreeItemId, 100, 256, 257, "Jazyky");
			agenda.Codebook = () => new LanguagesCodebook();
			agendas.Add(agenda);

			agenda = new Agenda("Countries", 2002, SettingsTreeItemId, 110, 294, 294, "Země");
			agenda.Collection = core => core.GetCountries();
			agenda.NewItem = core => new Country(core);
			agenda.Add("Name", 278, "Název");
			agenda.Add("TextCode", 279, "Zkratka").MaxLength = 10;
			// Add returns the new field, so settings that only some fields need are set on the
			// returned object afterwards.
			AgendaField field = agenda.Add("Currency", 219, "Měna");
			field.GridPath = "Currency.Code";
			// The lambda works on the core it is given and reloads the currencies on every call;
			// the cast in the text selector assumes GetCurrencies holds Currency items.
			field.Options = core => options(core.GetCurrencies(), item => ((Currency)item).Code);
			field = agenda.Add("DefaultLanguage", 0, "Výchozí jazyk");
			field.GridPath = "DefaultLanguage.Name";
			field.Options = core => options(core.GetLanguages(), item => ((Language)item).Name);
			agendas.Add(agenda);

			agenda = new Agenda("Currencies", 2003, SettingsTreeItemId, 120, 300, 302, "Měny");
			agenda.Codebook = () => new CurrenciesCodebook();
			agendas.Add(agenda);

			agenda = new Agenda("Manufacturers", 2004, SettingsTreeItemId, 130, 350, 353, "Výrobci");
			// Only the three catalogue agendas (manufacturers, suppliers, properties) set a change
			// right; the others leave ChangeRight as Agenda initialises it.
			agenda.ChangeRight = "MANAGER.CATALOGUE.CHANGE";
			agenda.Collection = core => core.GetManufacturers();
			agenda.NewItem = core => new Manufacturer(core);
			agenda.Add("Name", 354, "Název");
			agendas.Add(agenda);

			agenda = new Agenda("Suppliers", 2005, SettingsTreeItemId, 140, 330, 333, "Dodavatelé");
			agenda.ChangeRight = "MANAGER.CATALOGUE.CHANGE";
			agenda.Collection = core => core.GetSuppliers();
			agenda.NewItem = core => new Supplier(core);
			agenda.Add("Name", 334, "Název");
			agendas.Add(agenda);

			agenda = new Agenda("Properties", 2006, SettingsTreeItemId, 150, 800, 802, "Vlastnosti zboží");
			agenda.ChangeRight = "MANAGER.CATALOGUE.CHANGE";
			agenda.Collection = core => core.GetProperties(false);
			agenda.NewItem = core => new Property(core);
			agenda.Add("Name", 803, "Název");
			field = agenda.Add("Type", 804, "Typ");
			field.GridPath = null;
			// Property types come from the enum, not from a collection, so this list has no empty
			// option.
			field.Options = core => propertyTypes();
			agenda.Add("Description", 779, "Popis");
			agendas.Add(agenda);

			agenda = new Agenda("VATRates", 2007, SettingsTreeItemId, 160, 608, 392, "Sazby DPH");
			agenda.Collection = core => core.GetVatRates();
			agenda.NewItem = core => new VATRate(core);
			agenda.Add("Name", 393, "Název");
			agendas.Add(agenda);

			agenda = new Agenda("PriceLists", 500000100, GlobalSettingsTreeItemId, 100, 365, 367, "Ceníky");
			agenda.Collection = core => core.GetPriceLists();
			agenda.NewItem = core => new PriceList(core);
			agenda.Add("Name", 369, "Název");
			field = agenda.Add("Supplier", 376, "Dodavatel");
			field.GridPath = "Supplier.Name";
			field.Options = core => options(core.GetSuppliers(), item => ((Supplier)item).Name);
			agendas.Add(agenda);

			agenda = new Agenda("Payments", 600000100, OrderSettingsTreeItemId, 100, 950, 952, "Způsoby platby");
			agenda.Collection = core => core.GetPayments(false);
			agenda.NewItem = core => new PaymentMethod(core);
			agenda.Add("Name", 953, "Název");
			agenda.Add("Enabled", 954, "Používat platbu");
			agendas.Add(agenda);

			agenda = new Agenda("DeliveryMethods", 600000200, OrderSettingsTreeItemId, 200, 590, 590, "Způsoby dopravy");
			agenda.Collection = core => core.GetDeliveryMethods(false);
			agenda.NewItem = core => new DeliveryMethod(core);
			agenda.Add("Name", 592, "Název");
			agenda.Add("Enabled", 628, "Používat tento způsob dopravy");
			agendas.Add(agenda);

			// This agenda and all its fields pass 0 where the other agendas pass numeric text IDs,
			// leaving only the string labels.
			agenda = new Agenda("ProcessingReasonKinds", 888000200, GDPRTreeItemId, 200, 0, 0, "Důvody zpracování osobních údajů");
			agenda.Collection = core => new ProcessingReasonKindCollection(core, "ProcessingReasonKinds");
			agenda.NewItem = core => new ProcessingReasonKind(core);
			agenda.Add("Code", 0, "Kód");
			agenda.Add("Name", 0, "Název");
			field = agenda.Add("HolderType", 0, "Použití");
			field.GridPath = null;
			// A fixed list of the two PersonalDataHolder constants with no empty option, each
			// labelled by InstanceInfo.GetText with a key and a Czech default as the second
			// argument.
			field.Options = core => new List<AgendaOption> {
				new AgendaOption(PersonalDataHolder.HOLDER_ACCOUNT, InstanceInfo.GetText("ProcessingReasonKinds.HolderType.Account", "Účet zákazníka")),
				new AgendaOption(PersonalDataHolder.HOLDER_ORDER, InstanceInfo.GetText("ProcessingReasonKinds.HolderType.Order", "Objednávka")) };
			agenda.Add("IsConsent", 0, "Souhlas");
			agenda.Add("AutoAssign", 0, "Přiřazovat automaticky").GridPath = null;
			agenda.Add("ValidityDays", 0, "Platnost (dny)").GridPath = null;
			agenda.Add("Enabled", 0, "Používat");
			agendas.Add(agenda);
			return agendas;
		}

		/// <summary>
		/// Volby pripojeneho objektu: prazdna volba (bez objektu) a zaznamy kolekce.
		/// </summary>
		private static List<AgendaOption> options(BasicCollection collection, System.Func<BaseBusinessObject, string> text)
		{
			// The first option has a null value and an empty text, so a linked object can be
			// cleared; an empty collection yields only this option, and two currencies yield three
			// options.
			List<AgendaOption> list = new List<AgendaOption> { new AgendaOption(null, string.Empty) };
			for (int i = 0; i < collection.Count; i++)
			{
				// Items are cast to BaseBusinessObject, so every collection passed here must hold
				// objects derived from it, else the cast throws InvalidCastException.
				BaseBusinessObject item = (BaseBusinessObject)collection[i];
				list.Add(new AgendaOption(item, text(item)));
			}
			return list;
		}

		/// <summary>
		/// Typy vlastnosti zbozi (EnumPropertyType) s texty "CodebookContainer.Properties.Type.TypeString" atd.
		/// </summary>
		private static List<AgendaOption> propertyTypes()
		{
			string[] defaults = { "Text", "Dlouhý text", "Číslo", "Ano/ne", "Datum a čas", "Datum", "Obrázek" };
			List<AgendaOption> list = new List<AgendaOption>();
			// A member's integer value indexes defaults for its fallback text, and its name
			// completes the text key. So the member with value 2 is looked up as
			// "Properties.Type." plus its name, with "Číslo" as the default; the values must stay
			// within 0 to 6.
			foreach (EnumPropertyType type in System.Enum.GetValues(typeof(EnumPropertyType)))
				list.Add(new AgendaOption((int)type, InstanceInfo.GetText("Properties.Type." + type, defaults[(int)type])));
			return list;
		}
	}
}
