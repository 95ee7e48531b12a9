namespace Quaretix.InShop.BusinessLayer.Loyalty
{
	/// <summary>
	/// Nastaveni vernostniho (bodoveho) programu obchodu: zapnuti, zakladani vernostnich uctu, ziskavani
	/// bodu za objednavky (GainForOrderSetting) a nakup za body (BuyingForPointsSetting). Nacte se pri
	/// vytvoreni ze sekce globalniho nastaveni LOYALTY, SaveSetting ji zapise (zalozi, chybi-li).
	/// </summary>
	public class LoyaltySetting
	{
		public const string SECTION_CODE = "LOYALTY";
		private const string SUBSECTION_COMMON = "COMMON";

		private readonly BusinessCore _BusinessCore;

		public LoyaltySetting(BusinessCore inBusinessCore)
		{
			_BusinessCore = inBusinessCore;
			GainForOrderSetting = new GainForOrderSetting();
			BuyingForPointsSetting = new BuyingForPointsSetting(inBusinessCore);
			GlobalSettSection section = inBusinessCore.GetGlobalSettSection(SECTION_CODE);
			if (section == null)
				return;
			ModuleEnabled = section.FindValue(SUBSECTION_COMMON, "MODULEENABLED", false);
			AutoCreateAccount = section.FindValue(SUBSECTION_COMMON, "AUTOCREATEACCOUNT", false);
			FreeDeliveryOnProductForPoints = section.FindValue(SUBSECTION_COMMON, "FREEDELIVERYONPRODUCTFORPOINTS", false);
			GainForOrderSetting.Load(section);
			BuyingForPointsSetting.Load(section);
		}

		/// <summary>
		/// Vernostni program je zapnuty.
		/// </summary>
		public bool ModuleEnabled { get; set; }

		/// <summary>
		/// Zakaznikovi se pri prvni objednavce zalozi vernostni ucet.
		/// </summary>
		public bool AutoCreateAccount { get; set; }

		/// <summary>
		/// Objednavka zbozi koupeneho za body ma dopravu zdarma.
		/// </summary>
		public bool FreeDeliveryOnProductForPoints { get; set; }

		public GainForOrderSetting GainForOrderSetting { get; private set; }

		public BuyingForPointsSetting BuyingForPointsSetting { get; private set; }

		/// <summary>
		/// Zapise nastaveni do sekce LOYALTY.
		/// </summary>
		public void SaveSetting()
		{
			GlobalSettSection section = _BusinessCore.GetGlobalSettSection(SECTION_CODE);
			if (section == null)
			{
				section = _BusinessCore.CreateGlobalSettSection();
				section.SectionCode = SECTION_CODE;
			}
			section.PrepareForUpdate();
			section.SetValue(SUBSECTION_COMMON, "MODULEENABLED", ModuleEnabled);
			section.SetValue(SUBSECTION_COMMON, "AUTOCREATEACCOUNT", AutoCreateAccount);
			section.SetValue(SUBSECTION_COMMON, "FREEDELIVERYONPRODUCTFORPOINTS", FreeDeliveryOnProductForPoints);
			GainForOrderSetting.Save(section);
			BuyingForPointsSetting.Save(section);
			section.Save();
		}
	}
}
